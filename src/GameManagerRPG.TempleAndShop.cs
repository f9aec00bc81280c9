/*
 * Draws the preview of a move on the board and runs the temple and shop actions, all as
 * game-manager methods that read and write the static GlobalData and LevelData state. TracePath
 * turns a path-finder result into parallel coordinate and direction lists, then places tagged
 * marker objects along the path; when the target cell holds a mob it also marks tiles in range.
 * TestPoison and TestFire apply damage turn by turn, straight to life during a fight and into
 * pending totals outside one. Each purchase method checks its gold or piety cost first and plays a
 * refusal sound when the check fails. Benedictions share BenedictionChosen, and a tier-two
 * purchase needs the matching tier-one value.
 */
using UnityEngine;
using System;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// Builds the preview of a move from the player's tile to the selected tile (boardX, boardY).
	/// It does nothing while cantRun is set, when that tile is set in the darks layer, or when it
	/// is the player's own tile. aPathX, aPathY and aDir are parallel lists. Index 0 is the start,
	/// with direction 0. Each later entry stores the direction of the step that reached it: 1 for
	/// +X, 3 for -X, 4 for +Y and 2 for -Y.
	/// </summary>
	void TracePath () {
		if (!GameManagerRPG.cantRun){
			if ((LevelData.dataDarksLayer [GlobalData.boardX, GlobalData.boardY] == false) ) {
				if (GlobalData.PlayerPosX != GlobalData.boardX || GlobalData.PlayerPosY != GlobalData.boardY) {
					// The result is a linked list walked through next, and its first node is taken
					// as the player's tile. A null result leaves the lists and markers untouched.
					pathFound = PathFinder.FindPath (world, new Point3D (GlobalData.PlayerPosX, GlobalData.PlayerPosY, 0), new Point3D (GlobalData.boardX, GlobalData.boardY, 0));
					if (pathFound != null) {
						aPathX.Clear ();
						aPathY.Clear ();
						aMobX.Clear ();
						aMobY.Clear ();
						aDir.Clear ();
						int num = 0;
						bool isMoveDiag = false;
						bool canMove = false;
						// This is the first step's delta. When both parts are 1 in absolute value
						// the step is diagonal, and it is split into two orthogonal steps so that
						// each entry differs from the one before it on one axis only.
						int moveX = pathFound.next.position.X - pathFound.position.X;
						int moveY = pathFound.next.position.Y - pathFound.position.Y;
						int moveXPos = Mathf.Abs (moveX);
						int moveYPos = Mathf.Abs (moveY);
						if (moveXPos == 1 && moveYPos == 1) {
							// The horizontal corner is tried first, then the vertical one. For
							// example, from (3,3) toward (4,4) the lists get (3,3) with direction
							// 0 and then (4,3) with direction 1 if (4,3) is free. Otherwise they
							// get (3,3) and then (3,4) with direction 4. In both cases num ends at
							// 1, the index of the corner.
							if (world.PositionIsFree (new Point3D (GlobalData.PlayerPosX + moveX, GlobalData.PlayerPosY, 0))) {
								aPathX.Add (GlobalData.PlayerPosX);
								aPathY.Add (GlobalData.PlayerPosY);
								aDir.Add (0);
								aPathX.Add (GlobalData.PlayerPosX + moveX);
								aPathY.Add (GlobalData.PlayerPosY);
								if (moveX == 1) {
									aDir.Add (1);
								} else {
									aDir.Add (3);
								}
								isMoveDiag = true;
								num++;
							} else if (world.PositionIsFree (new Point3D (GlobalData.PlayerPosX, GlobalData.PlayerPosY + moveY, 0))) {
								aPathX.Add (GlobalData.PlayerPosX);
								aPathY.Add (GlobalData.PlayerPosY);
								aDir.Add (0);
								aPathX.Add (GlobalData.PlayerPosX);
								aPathY.Add (GlobalData.PlayerPosY + moveY);
								if (moveY == 1) {
									aDir.Add (4);
								} else {
									aDir.Add (2);
								}
								isMoveDiag = true;
								num++;
							} else {
								// Both corners are blocked. Setting canMove here skips everything
								// below, so no markers are drawn for this target.
								canMove = true;
								pathFound = null;
							}
						}
						if (!canMove) {
							if (isMoveDiag) {
								// Moves past the diagonal node and appends it after the corner.
								// Its direction is measured from the corner at index 1, and num
								// becomes 2.
								pathFound = pathFound.next;
								moveX = pathFound.position.X - aPathX [1];
								moveY = pathFound.position.Y - aPathY [1];
								aPathX.Add (pathFound.position.X);
								aPathY.Add (pathFound.position.Y);
								if (moveX == 1) {
									aDir.Add (1);
								} else if (moveX == -1) {
									aDir.Add (3);
								} else if (moveY == 1) {
									aDir.Add (4);
								} else {
									aDir.Add (2);
								}
								num++;
							} else {
								// For a straight first step, index 0 is the player's tile and
								// index 1 is the first node, so num ends at 1.
								aPathX.Add (GlobalData.PlayerPosX); 
								aPathY.Add (GlobalData.PlayerPosY);
								aDir.Add (0);
								pathFound = pathFound.next;
								moveX = pathFound.position.X - GlobalData.PlayerPosX;
								moveY = pathFound.position.Y - GlobalData.PlayerPosY;
								aPathX.Add (pathFound.position.X);
								aPathY.Add (pathFound.position.Y);
								if (moveX == 1) {
									aDir.Add (1);
								} else if (moveX == -1) {
									aDir.Add (3);
								} else if (moveY == 1) {
									aDir.Add (4);
								} else {
									aDir.Add (2);
								}
								num++;
							}
							// Appends each remaining node. num stays the index of the last entry,
							// so each direction comes from the step between consecutive entries. A
							// delta that is neither +1 nor -1 on X falls through to the Y tests,
							// and anything other than +1 on Y is stored as 2.
							while (pathFound.next != null) {
								pathFound = pathFound.next;
								moveX = pathFound.position.X - aPathX [num];
								moveY = pathFound.position.Y - aPathY [num];
								aPathX.Add (pathFound.position.X);
								aPathY.Add (pathFound.position.Y);
								num++;
								if (moveX == 1) {
									aDir.Add (1);
								} else if (moveX == -1) {
									aDir.Add (3);
								} else if (moveY == 1) {
									aDir.Add (4);
								} else {
									aDir.Add (2);
								}

							
							}
							// Splits the target cell's object string. Its field 0 decides between
							// plain path markers and the ranged drawing used for a mob.
							testValues (GlobalData.boardX, GlobalData.boardY);	
							int num2 = aPathX.Count - 1;
							toMoveNumbers = aPathX.Count - 1;
							// Each middle tile i gets a prefab chosen from the pair (direction
							// into i, direction out of i): 0 for a straight vertical run, 1 for a
							// straight horizontal run, and 2 to 5 for the four kinds of turn. The
							// start and target tiles are skipped. If a pair matches no test,
							// numPrefab keeps its earlier value.
							if (indexValues [0] != "MOB") {
								for (int i = 1; i < aPathX.Count - 1; i++) {
									if ((aDir [i] == 2 && aDir [i + 1] == 2) || (aDir [i] == 4 && aDir [i + 1] == 4)) {
										numPrefab = 0;
									} else if ((aDir [i] == 1 && aDir [i + 1] == 1) || (aDir [i] == 3 && aDir [i + 1] == 3)) {
										numPrefab = 1;
									} else if ((aDir [i] == 4 && aDir [i + 1] == 1) || (aDir [i] == 3 && aDir [i + 1] == 2)) {
										numPrefab = 2;
									} else if ((aDir [i] == 2 && aDir [i + 1] == 1) || (aDir [i] == 3 && aDir [i + 1] == 4)) {
										numPrefab = 3;
									} else if ((aDir [i] == 1 && aDir [i + 1] == 4) || (aDir [i] == 2 && aDir [i + 1] == 3)) {
										numPrefab = 4;
									} else if ((aDir [i] == 1 && aDir [i + 1] == 2) || (aDir [i] == 4 && aDir [i + 1] == 3)) {
										numPrefab = 5;
									} else if ((aDir [i] == 1 && aDir [i + 1] == 4) || (aDir [i] == 2 && aDir [i + 1] == 3)) {
										numPrefab = 4;
									}

									// Markers are tagged "path" and placed at 64 world units per
									// tile, at z -4.
									GameObject gameObject = (GameObject)Instantiate (GameData.inPathPrefabs [numPrefab], base.transform.position, base.transform.rotation);
									gameObject.tag = "path";
									gameObject.transform.position = new Vector3 ((float)(aPathX [i] * 64), (float)(aPathY [i] * 64), -4f);
								}
								GameObject gameObject3;
								// Chooses the target tile's marker. It is prefab 16 under the wall
								// spell, and 17 under the ice spell on a special tile of value 2.
								// Otherwise it is the arrival direction plus 5; for example, a
								// last step of -Y (direction 2) gives prefab 7.
								if (GlobalData.WallSpell) {
									gameObject3 = (GameObject)Instantiate (GameData.inPathPrefabs [16], base.transform.position, base.transform.rotation);
								} else if (GlobalData.IceSpell && LevelData.dataSpecialTilesLayer [GlobalData.boardX, GlobalData.boardY] == 2) {
									gameObject3 = (GameObject)Instantiate (GameData.inPathPrefabs [17], base.transform.position, base.transform.rotation);
								} else {
									gameObject3 = (GameObject)Instantiate (GameData.inPathPrefabs [aDir [num2] + 5], base.transform.position, base.transform.rotation);
								}
								gameObject3.tag = "path";
								gameObject3.transform.position = new Vector3 ((float)(GlobalData.boardX * 64), (float)(GlobalData.boardY * 64), -4f);
							} else {
								// For a mob target, num5 starts as the class range. The walk goes
								// back from the target while the earlier steps keep the final
								// direction. It records the tile behind the current one in
								// aMobX/aMobY and stops when the range is used up, then sets
								// PlayerMoveX/Y to the tile behind the last one counted.
								int num3 = aPathX.Count - 2;
								int num4 = aPathX.Count - 1;
								int num5 = LevelData.playerRange [GlobalData.PLAYER_CLASSNUM];
								int num6 = 0;
								switch (aDir [aPathX.Count - 1]) {
								case 1:
									// aDir[0] is 0, so the walk stops at the start at the latest.
									// Example: range 2 and a row path with x = 0,1,2,3 and
									// directions 0,1,1,1. With num6 = 0 it records x 2; with num6
									// = 1 it records x 1. The range then reaches 0, and
									// PlayerMoveX becomes aPathX[1] - 1 = 0.
									while (num5 != 0 && aDir [num3 - num6] == 1) {
										if (LevelData.dataTilesLayer [aPathX [num4 - num6] - 1, aPathY [num4 - num6]] == false) {
											aMobX.Add (aPathX [num4 - num6] - 1);
											aMobY.Add (aPathY [num4 - num6]);
											num5--;
											num6++;
										}
									}
									GlobalData.PlayerMoveX = aPathX [num4 - num6] - 1;
									GlobalData.PlayerMoveY = aPathY [num4 - num6];
									break;
								case 2:
									// Does the same walk for a final -Y step, where the tile
									// behind is one row up (+1 on Y).
									while (num5 != 0 && aDir [num3 - num6] == 2) {
										if (LevelData.dataTilesLayer [aPathX [num4 - num6], aPathY [num4 - num6] + 1] == false) {
											aMobX.Add (aPathX [num4 - num6]);
											aMobY.Add (aPathY [num4 - num6] + 1);
											num5--;
											num6++;
										}
									}
									GlobalData.PlayerMoveX = aPathX [num4 - num6];
									GlobalData.PlayerMoveY = aPathY [num4 - num6] + 1;
									break;
								case 3:
									// Does the same walk for a final -X step, where the tile
									// behind is at +1 on X.
									while (num5 != 0 && aDir [num3 - num6] == 3) {
										if (LevelData.dataTilesLayer [aPathX [num4 - num6] + 1, aPathY [num4 - num6]] == false) {
											aMobX.Add (aPathX [num4 - num6] + 1);
											aMobY.Add (aPathY [num4 - num6]);
											num5--;
											num6++;
										}
									}
									GlobalData.PlayerMoveX = aPathX [num4 - num6] + 1;
									GlobalData.PlayerMoveY = aPathY [num4 - num6];
									break;
								case 4:
									// Does the same walk for a final +Y step, where the tile
									// behind is at -1 on Y.
									while (num5 != 0 && aDir [num3 - num6] == 4) {
										if (LevelData.dataTilesLayer [aPathX [num4 - num6], aPathY [num4 - num6] - 1] == false) {
											aMobX.Add (aPathX [num4 - num6]);
											aMobY.Add (aPathY [num4 - num6] - 1);
											num5--;
											num6++;
										}
									}
									GlobalData.PlayerMoveX = aPathX [num4 - num6];
									GlobalData.PlayerMoveY = aPathY [num4 - num6] - 1;
									break;
								}
								// Draws ordinary markers up to the tile before the range tiles. In
								// the example above, with Count 4 and two mob tiles, this loop
								// draws nothing because 1 is not below 4 - 2 - 1.
								num6 = 1;
								for (; num6 < aPathX.Count - aMobX.Count - 1; num6++) {
									if ((aDir [num6] == 2 && aDir [num6 + 1] == 2) || (aDir [num6] == 4 && aDir [num6 + 1] == 4)) {
										numPrefab = 0;
									} else if ((aDir [num6] == 1 && aDir [num6 + 1] == 1) || (aDir [num6] == 3 && aDir [num6 + 1] == 3)) {
										numPrefab = 1;
									} else if ((aDir [num6] == 4 && aDir [num6 + 1] == 1) || (aDir [num6] == 3 && aDir [num6 + 1] == 2)) {
										numPrefab = 2;
									} else if ((aDir [num6] == 2 && aDir [num6 + 1] == 1) || (aDir [num6] == 3 && aDir [num6 + 1] == 4)) {
										numPrefab = 3;
									} else if ((aDir [num6] == 1 && aDir [num6 + 1] == 4) || (aDir [num6] == 2 && aDir [num6 + 1] == 3)) {
										numPrefab = 4;
									} else if ((aDir [num6] == 1 && aDir [num6 + 1] == 2) || (aDir [num6] == 4 && aDir [num6 + 1] == 3)) {
										numPrefab = 5;
									} else if ((aDir [num6] == 1 && aDir [num6 + 1] == 4) || (aDir [num6] == 2 && aDir [num6 + 1] == 3)) {
										numPrefab = 4;
									}

									GameObject gameObject4 = (GameObject)Instantiate (GameData.inPathPrefabs [numPrefab], base.transform.position, base.transform.rotation);
									gameObject4.tag = "path";
									gameObject4.transform.position = new Vector3 ((float)(aPathX [num6] * 64), (float)(aPathY [num6] * 64), -4f);
								}

								// The last aMobX.Count middle tiles get range markers: 11 for a
								// vertical pair and 10 for a horizontal one. In the example,
								// indices 1 and 2 both get prefab 10.
								num6 = aPathX.Count - aMobX.Count - 1;
								for (; num6 < aPathX.Count - 1; num6++) {
									if ((aDir [num6] == 2 && aDir [num6 + 1] == 2) || (aDir [num6] == 4 && aDir [num6 + 1] == 4)) {
										numPrefab = 11;
									} else if ((aDir [num6] == 1 && aDir [num6 + 1] == 1) || (aDir [num6] == 3 && aDir [num6 + 1] == 3)) {
										numPrefab = 10;
									}

									GameObject gameObject4 = (GameObject)Instantiate (GameData.inPathPrefabs [numPrefab], base.transform.position, base.transform.rotation);
									gameObject4.tag = "path";
									gameObject4.transform.position = new Vector3 ((float)(aPathX [num6] * 64), (float)(aPathY [num6] * 64), -4f);
								}
								num2 = aPathX.Count - 1;
								GameObject gameObject5;
								// Chooses the target marker for a mob. It is 17 under the ice
								// spell and 18 under either power-spell flag. Otherwise it is the
								// arrival direction plus 11, which gives 12 to 15.
								if (GlobalData.IceSpell) {
									gameObject5 = (GameObject)Instantiate (GameData.inPathPrefabs [17], base.transform.position, base.transform.rotation);
								} else if (GlobalData.PowerSpell || GlobalData.PowerSpellAttack) {
									gameObject5 = (GameObject)Instantiate (GameData.inPathPrefabs [18], base.transform.position, base.transform.rotation);
								} else {
									gameObject5 = (GameObject)Instantiate (GameData.inPathPrefabs [aDir [num2] + 11], base.transform.position, base.transform.rotation);
								}
								gameObject5.tag = "path";
								gameObject5.transform.position = new Vector3 ((float)(GlobalData.boardX * 64), (float)(GlobalData.boardY * 64), -4f);
							}
						}
					}
				}
			}
		}
	}

	void ReplaceVsMob () {
	}

	/// <summary>
	/// Destroys every object that currently carries the tag. TracePath tags its markers "path", so
	/// passing that tag clears a drawn preview. Unity destroys objects at the end of the frame, so
	/// a tag search later in the same frame can still return them.
	/// </summary>
	void DestroyTagObjects (string tagName) {
		GameObject[] array = GameObject.FindGameObjectsWithTag (tagName);
		GameObject[] array2 = array;
		foreach (GameObject gameObject in array2) {
			UnityEngine.Object.Destroy (gameObject);
		}
	}

	/// <summary>
	/// Splits the object-layer string at (x, y) on chArray into indexValues and parses fields 1 to
	/// 3 into values[1..3]. Field 0 stays as text, and TracePath compares it with "MOB". The string
	/// needs at least four fields, the last three being integers; otherwise the indexing or
	/// int.Parse throws.
	/// </summary>
	void testValues (int x,int y) {
		indexValues = LevelData.dataObjectsLayer [x, y].Split (chArray);
		values [1] = int.Parse (indexValues [1]);
		values [2] = int.Parse (indexValues [2]);
		values [3] = int.Parse (indexValues [3]);
	}

	/// <summary>
	/// Does the same parse into indexValues2 and values2. It also builds firsttwo, the text of
	/// fields 0 and 1 joined with no separator; for example, fields "A" and "3" give "A3".
	/// </summary>
	void testValues2 (int x,int y) {
		indexValues2 = LevelData.dataObjectsLayer [x, y].Split (chArray);
		firsttwo = indexValues2 [0] + indexValues2 [1];
		values2 [1] = int.Parse (indexValues2 [1]);
		values2 [2] = int.Parse (indexValues2 [2]);
		values2 [3] = int.Parse (indexValues2 [3]);
	}

	/// <summary>
	/// Only splits the cell string into indexTest and parses nothing, so the fields need not be
	/// numeric.
	/// </summary>
	void testIndex (int x,int y) {
		indexTest = LevelData.dataObjectsLayer [x, y].Split (chArray);
	}

	/// <summary>
	/// Records deity 1 as the chosen religion, removes the first "QUESTION" object found by name,
	/// and opens the temple UI. ChooseDeity2 does the same for deity 2 with its own sound.
	/// </summary>
	void ChooseDeity1 () {
		AudioController.Play ("Benediction");
		GlobalData.inReligion = true;
		GlobalData.religionChosen = 1;
		GameObject gameObject = GameObject.Find ("QUESTION");
		Destroy (gameObject);
		UIManagerRPG.Instance.ShowTemple ();
	}

	void ChooseDeity2 () {
		AudioController.Play ("Benediction2");
		GlobalData.inReligion = true;
		GlobalData.religionChosen = 2;
		GameObject gameObject = GameObject.Find ("QUESTION");
		Destroy (gameObject);
		UIManagerRPG.Instance.ShowTemple ();
	}

	/// <summary>
	/// Applies force turns of poison and then of regeneration. While poisoned, POISON_FORCE *
	/// POISON_POWER is added to playerdamages once, and the whole of playerdamages is then dealt on
	/// each turn. For example, starting at 0 with force 3 and power 2 gives 6 per turn, or 3 with
	/// resistance; two turns deal 6 in total with resistance.
	/// </summary>
	void TestPoison (int force) {
		if (GlobalData.isPoisoned) {
			playerdamages += GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
			if (GlobalData.ResistPoison || GlobalData.CLOAKvsPOISON) {
				playerdamages /= 2;
			}
			for (int i = 0; i < force; i++) {
				if (GlobalData.POISON_ROUND > 0) {
					// Outside a fight the damage builds up in toPoisonDamage, where -1 means
					// nothing is pending, so that value is reset to 0 before the first addition.
					// In a fight, life drops at once.
					if (!inFight) {
						if (toPoisonDamage == -1f) {
							toPoisonDamage = 0f;
						}
						toPoisonDamage += (float)playerdamages;

					} else {
						GlobalData.PLAYER_LIFE -= (float)playerdamages;
					}
				}
				// POISON_ROUND counts down on every turn, including turns that deal no damage.
				// Reaching 0 or below ends the poison and clears its stats.
				GlobalData.POISON_ROUND--;
			}
			if (GlobalData.POISON_ROUND <= 0) {
				GlobalData.isPoisoned = false;
				GlobalData.POISON_FORCE = 0;
				GlobalData.POISON_POWER = 0;
				UIManagerRPG.Instance.UpdatePlayerStats ();
				UIManagerRPG.Instance.RemovePoison ();
				ColorRarityPlayer();
			}
		}
		// Regeneration heals 20% of max life per turn, rounded. In a fight this is cut to 20% of
		// that amount, rounded up, and life is capped at max. For example, max 50 gives 10, or 2
		// in a fight. The test sits at the loop's end, so one heal always happens. With force 0,
		// num never equals force, and healing goes on until POWER_RegenRound runs out.
		if (GlobalData.POWER_Regen) {
			int num = 0;
			int num2 = 0;
			do {
				num2 = Mathf.RoundToInt (GlobalData.PLAYER_LIFEMAX * 20f / 100f);
				if (inFight) {
					num2 = Mathf.CeilToInt (num2 * 20f / 100f);
				}
				GlobalData.PLAYER_LIFE += (float)num2;
				if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
					GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
				}
				UIManagerRPG.Instance.UpdatePlayerStats ();
				GlobalData.POWER_RegenRound--;
				ModifLife (num2, -1);
				AudioController.Play ("HealingTile");
				num++;
			} while (num != force && GlobalData.POWER_RegenRound > 0);
			if (GlobalData.POWER_RegenRound <= 0) {
				ResetPower ();
			}
		}
	}

	/// <summary>
	/// Burns the player for force turns out of the isOnFire turns left. A negative force counts as
	/// 0. If the turns left are no more than force, force is cut to them, the flame visuals are
	/// switched off and the fire ends; otherwise isOnFire just drops by force. For example, 3 turns
	/// left and force 5 burns 3 turns and ends the fire.
	/// </summary>
	void TestFire (int force) {
		if (GlobalData.isOnFire != 0) {
			if (force <= 0) {
				force = 0;
			}
			if (GlobalData.isOnFire <= force) {
				// The fire table row is DUNGEON_ZONE - 1, so the zone must be at least 1.
				playerdamages += LevelData.DamageFire [GlobalData.DUNGEON_ZONE - 1, 1] * GlobalData.isOnFire;
				force = GlobalData.isOnFire;
				if (inFight && GlobalData.MOB_TYPE == 8) {
					playerdamages = Mathf.CeilToInt (playerdamages / 2f);
				}
				if (GlobalData.FIRERESIST) {
					playerdamages /= 2;
				}
				AudioController.Play ("FireOff");
				animatedFlame.SetActive (false);
				flameOn = false;
				effectFire.SetActive (false);
				effectDragonFire.SetActive (false);
				GlobalData.isOnFire = 0;
			} else {
				playerdamages += LevelData.DamageFire [GlobalData.DUNGEON_ZONE - 1, 1] * force;
				GlobalData.isOnFire -= force;
				if (GlobalData.FIRERESIST) {
					playerdamages /= 2;
				}
			}
			// Damage actually dealt is per turn times the turns burnt, halved by fire resistance,
			// whatever playerdamages became above. For example, 4 per turn for 3 turns with
			// resistance gives 6. Out of a fight it builds up in toFireDamage, where -1 means
			// nothing is pending.
			int num = LevelData.DamageFire [GlobalData.DUNGEON_ZONE - 1, 1] * force;
			if (GlobalData.FIRERESIST) {
				num /= 2;
			}
			if (!inFight) {
				if (toFireDamage == -1f) {
					toFireDamage = 0f;
				}
				toFireDamage += (float)num;
			} else {
				GlobalData.PLAYER_LIFE -= (float)num;
			}
		}
	}

	/// <summary>
	/// Each of these three methods removes the first active object with its name. BuyCleansing,
	/// BuyIshtar2 and Silvanus2 name their effect "CureEffect", which DestroyEffectCure finds.
	/// </summary>
	void DestroyEffectWall () {
		GameObject gameObject = GameObject.Find ("WallEffect");
		Destroy (gameObject);
	}

	void DestroyEffectIce () {
		GameObject gameObject = GameObject.Find ("IceSpellEffect");
		Destroy (gameObject);
	}

	void DestroyEffectCure () {
		GameObject gameObject = GameObject.Find ("CureEffect");
		Destroy (gameObject);
	}
		
	/// <summary>
	/// Buys shop item numItem, reading -1 as item 0. The price is taken only when gold covers it
	/// and the inventory is not full. For "Weapon", "Armor" and "Accessory" the type string picks
	/// the flag buyItem1, 2 or 3 and adds the item to the inventory. If that slot's equipped index
	/// is -1, ShowUpgradePlayer runs first and the item is also equipped at once.
	/// </summary>
	void BuyEquip (int numItem) {
		if (numItem == -1) {
			numItem = 0;
		}
		if (GlobalData.PLAYER_GOLD >= Inventory.equip [numItem].price && !GlobalData.InventoryFull) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= Inventory.equip [numItem].price;
			if (Inventory.equip [numItem].type == "Weapon") {
				if (GlobalData.weaponEquiped == -1) {
					ShowUpgradePlayer ();
					GlobalData.buyItem1 = true;
					Inventory.Instance.AddShopItem (numItem);
					Inventory.Instance.EquipItem (numItem, false, GlobalData.DUNGEON_ZONE);
				} else {
					GlobalData.buyItem1 = true;
					Inventory.Instance.AddShopItem (numItem);
				}
			} else if (Inventory.equip [numItem].type == "Armor") {
				if (GlobalData.armorEquiped == -1) {
					ShowUpgradePlayer ();
					GlobalData.buyItem2 = true;
					Inventory.Instance.AddShopItem (numItem);
					Inventory.Instance.EquipItem (numItem, false, GlobalData.DUNGEON_ZONE);
				} else {
					GlobalData.buyItem2 = true;
					Inventory.Instance.AddShopItem (numItem);
				}
			} else if (Inventory.equip [numItem].type == "Accessory") {
				if (GlobalData.accessoryEquiped == -1) {
					ShowUpgradePlayer ();
					GlobalData.buyItem3 = true;
					Inventory.Instance.AddShopItem (numItem);
					Inventory.Instance.EquipItem (numItem, false, GlobalData.DUNGEON_ZONE);
				} else {
					GlobalData.buyItem3 = true;
					Inventory.Instance.AddShopItem (numItem);
				}
			}
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// The potion costs 100 gold, and buyItem4 allows only one to be held at a time. DrinkHeal
	/// clears the flag so another can be bought.
	/// </summary>
	void BuyPotion () {
		if (GlobalData.PLAYER_GOLD >= 100 && !GlobalData.buyItem4) {
			AudioController.Play ("Cash");
			GlobalData.PLAYER_GOLD -= 100;
			UIManagerRPG.Instance.ShowPotion ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			GlobalData.buyItem4 = true;
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Costs 50 gold and is refused once manaTaken equals exactly 20. This method does not change
	/// that counter itself.
	/// </summary>
	void BuyMana () {
		if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.manaTaken != 20) {
			AudioController.Play ("Cash");
			UIManagerRPG.Instance.TakeManaCharm ();
			GlobalData.PLAYER_GOLD -= 50;
			UIManagerRPG.Instance.UpdatePlayerStats ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Uses the same rule as BuyMana, with 50 gold and a chikenTaken limit of 20 that is not
	/// changed here.
	/// </summary>
	void BuyChicken () {
		if (GlobalData.PLAYER_GOLD >= 50 && GlobalData.chikenTaken != 20) {
			AudioController.Play ("Cash");
			UIManagerRPG.Instance.TakeChicken ();
			GlobalData.PLAYER_GOLD -= 50;
			UIManagerRPG.Instance.UpdatePlayerStats ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Uses the held potion. It removes the potion's shop object, whose name ends with the player
	/// class, and its button. It then heals half of max life, capped at max; for example, 30 of 100
	/// becomes 80, and 70 becomes 100.
	/// </summary>
	void DrinkHeal () {
		GameObject gameObject = GameObject.Find ("ShopItem4" + GlobalData.PLAYER_CLASS);
		Destroy (gameObject);
		GameObject gameObject2 = GameObject.Find ("buttonUI6");
		Destroy (gameObject2);
		GlobalData.buyItem4 = false;
		PlaceEffect (9);
		AudioController.Play ("HealingTile");
		GlobalData.PLAYER_LIFE += GlobalData.PLAYER_LIFEMAX / 2f;
		if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
		}
		UIManagerRPG.Instance.UpdatePlayerStats ();
	}

	/// <summary>
	/// Costs 40 piety and lifts every curse, the poison and the weakness. Curses 2 and 3 are undone
	/// by doubling life and mana together with their maxima, before all four flags and icons are
	/// cleared.
	/// </summary>
	void BuyCleansing () {
		if (GlobalData.PLAYER_PIETY >= 40) {
			AudioController.Play ("Benediction");
			GlobalData.PLAYER_PIETY -= 40;
			AudioController.Play ("CastSpell");
			if (GlobalData.Cursed [2]) {
				GlobalData.PLAYER_LIFE *= 2f;
				GlobalData.PLAYER_LIFEMAX *= 2f;
			}
			if (GlobalData.Cursed [3]) {
				GlobalData.PLAYER_MANA *= 2f;
				GlobalData.PLAYER_MANAMAX *= 2f;
			}
			GlobalData.Cursed [0] = false;
			GlobalData.Cursed [1] = false;
			GlobalData.Cursed [2] = false;
			GlobalData.Cursed [3] = false;
			cursed [0].SetActive (false);
			cursed [1].SetActive (false);
			cursed [2].SetActive (false);
			cursed [3].SetActive (false);
			UIManagerRPG.Instance.UpdatePlayerStats ();
			GameObject gameObject = (GameObject)Instantiate (GameData.effectsPrefabs [1], player.transform.position, base.transform.rotation);
			gameObject.transform.parent = player.transform;
			gameObject.transform.localPosition = new Vector3 (0f, 0f, -4f);
			gameObject.name = "CureEffect";
			UIManagerRPG.Instance.ActiveSpell2 ();
			GlobalData.isPoisoned = false;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			// Gives back attack bonus lost to weakness: twice WEAKNESS_FORCE normally, and once
			// with ResistWeakness. BuyMarduk2 already adds one share when it grants that
			// resistance.
			if (GlobalData.ResistWeakness) {
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
			} else {
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE * 2;
			}
			// Total attack is base plus equipment, raised by 10% per bonus point. For example,
			// base 20, equipment 5 and bonus 2 give 25 + 5 = 30.
			float num = (float)(GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP)
				* ((float)GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f;
			GlobalData.PLAYER_ATTACK_TOTAL = (float)GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + num;
			GlobalData.WEAKNESS_FORCE = 0;
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
			ColorRarityPlayer ();

		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Benedictions share BenedictionChosen: 1 and 2 are the first deity's tiers, and 3 and 4 are
	/// the second deity's. A tier one costs 50 piety and is refused only when its own deity's value
	/// is already set, so it can replace a value from the other deity. A tier two costs 100 and
	/// needs that deity's tier one.
	/// </summary>
	void BuyIshtar1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			GlobalData.deity1Bene1 = true;
			AudioController.Play ("Benediction");
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.LifeBonus = 10;
			GlobalData.ResistPoison = false;
			// Max life grows by LifeBonus percent, rounded up, and life refills to the new max.
			// For example, max 55 gains 6 and becomes 61.
			GlobalData.PLAYER_LIFEMAX += Mathf.CeilToInt (GlobalData.PLAYER_LIFEMAX * GlobalData.LifeBonus / 100f);
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Grants poison resistance and cures any current poison, spawning the same effect object as
	/// BuyCleansing.
	/// </summary>
	void BuyIshtar2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction");
			GlobalData.deity1Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManagerRPG.Instance.RemovePoison ();
			GameObject gameObject = (GameObject)Instantiate (GameData.effectsPrefabs [1], player.transform.position, base.transform.rotation);
			gameObject.transform.parent = player.transform;
			gameObject.transform.localPosition = new Vector3 (0f, 0f, -4f);
			gameObject.name = "CureEffect";
			ColorRarityPlayer();
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Sets MOB_ATTACK_MALUS to 1 and clears ResistWeakness, which BuyMarduk2 sets again.
	/// </summary>
	void BuyMarduk1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.ResistWeakness = false;
			GlobalData.MOB_ATTACK_MALUS = 1;
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	void BuyMarduk2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.deity2Bene2 = true;
			GlobalData.BenedictionChosen = 4;
			GlobalData.ResistWeakness = true;
			// Adds WEAKNESS_FORCE to the attack bonus one point at a time. WEAKNESS_FORCE itself
			// is kept for BuyCleansing to settle.
			for (int i = 0; i < GlobalData.WEAKNESS_FORCE; i++) {
				GlobalData.PLAYER_ATTACK_BONUS++;
			}

			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Uses the same deity1Bene1 flag and BenedictionChosen value 1 as BuyIshtar1, so either
	/// purchase blocks the other. This one sets BonusPlant.
	/// </summary>
	void Silvanus1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 1 && GlobalData.BenedictionChosen != 2) {
			AudioController.Play ("Benediction2");
			GlobalData.deity1Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 1;
			GlobalData.BonusPlant = true;
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Has the same effects as BuyIshtar2 apart from the sound, and the same tier-one requirement.
	/// </summary>
	void Silvanus2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 1) {
			AudioController.Play ("Benediction");
			GlobalData.deity1Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 2;
			GlobalData.ResistPoison = true;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			GlobalData.isPoisoned = false;
			UIManagerRPG.Instance.RemovePoison ();
			GameObject gameObject = (GameObject)Instantiate (GameData.effectsPrefabs [1], player.transform.position, base.transform.rotation);
			gameObject.transform.parent = player.transform;
			gameObject.transform.localPosition = new Vector3 (0f, 0f, -4f);
			gameObject.name = "CureEffect";
			ColorRarityPlayer();
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Takes the same slot as BuyMarduk1, with value 3 and deity2Bene1, and sets BonusEarth
	/// instead.
	/// </summary>
	void Dunatis1 () {
		if (GlobalData.PLAYER_PIETY >= 50 && GlobalData.BenedictionChosen != 3 && GlobalData.BenedictionChosen != 4) {
			AudioController.Play ("Benediction2");
			GlobalData.deity2Bene1 = true;
			GlobalData.PLAYER_PIETY -= 50;
			GlobalData.BenedictionChosen = 3;
			GlobalData.BonusEarth = true;
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Accepts value 3 from either of the second deity's tier-one purchases, and sets BonusWalls.
	/// </summary>
	void Dunatis2 () {
		if (GlobalData.PLAYER_PIETY >= 100 && GlobalData.BenedictionChosen == 3) {
			AudioController.Play ("Benediction2");
			GlobalData.deity2Bene2 = true;
			GlobalData.PLAYER_PIETY -= 100;
			GlobalData.BenedictionChosen = 4;
			GlobalData.BonusWalls = true;
			UIManagerRPG.Instance.ShowBenediction ();
			UIManagerRPG.Instance.UpdatePlayerStats ();
			ToCancel ();
		} else {
			AudioController.Play ("NotGood");
		}
	}
}
